-- The first data of a new database: the roles admin and basic, the role 10001 that Admin/ResetDb gives its
-- sample accounts, and one administrator account,
-- code Admin, password admin (kept encrypted as the membership provider keeps it).
INSERT INTO [dbRoles] ([SCode], [RoleId]) VALUES ('admin', '6b0e3c1e-8f3a-4a51-9d0c-2f4f6a1d7c01');
INSERT INTO [dbRoles] ([SCode], [RoleId]) VALUES ('basic', '6b0e3c1e-8f3a-4a51-9d0c-2f4f6a1d7c02');
INSERT INTO [dbRoles] ([SCode], [RoleId]) VALUES ('10001', '6b0e3c1e-8f3a-4a51-9d0c-2f4f6a1d7c03');
INSERT INTO [dbEmployees] ([SCode], [FirstName], [LastName], [Pass], [Active], [PermAdmin], [Dep0], [EmployeeRoleId])
  VALUES ('Admin', 'Administrator', '', 'WuGKJ+YPqPE=', 1, 1, 1, '6b0e3c1e-8f3a-4a51-9d0c-2f4f6a1d7c01');
